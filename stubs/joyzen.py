# Stand-in for the joyzen.co.kr site, which cannot be reached from here: an HTTP proxy on 127.0.0.1
# serving, in EUC-KR, the pages that Joyzen.cs reads. python3 stubs/joyzen.py PORT ID:PASSWORD:NAME...
import collections, datetime, secrets, sys, urllib.parse
from http.server import BaseHTTPRequestHandler, HTTPServer

accounts = {account.split(':')[0]: account.split(':', 2)[1:] for account in sys.argv[2:]}
sessions, sent = {}, collections.Counter()


class Joyzen(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers['Content-Length'])).decode('ascii')
        self.do_GET(urllib.parse.parse_qs(body, encoding='euc-kr'))

    def do_GET(self, form={}):
        field = lambda name: form.get(name, [''])[0]
        path = urllib.parse.urlsplit(self.path).path
        member = sessions.get(self.headers.get('Cookie', '').partition('session=')[2].split(';')[0])
        self.send_response(200)
        page = ''
        if path == '/member/process.html':
            member = field('member_id')
            if accounts.get(member, [None])[0] == field('member_pw'):
                session = secrets.token_hex(8)
                sessions[session] = member
                self.send_header('Set-Cookie', 'session=%s; path=/' % session)
            else:
                page = '아이디나 패스워드가 맞지않습니다.'
        elif path == '/mypage/mem_modify.html' and member:
            page = "<td width=\"241\" style='padding-left:16'> %s</td>" % accounts[member][1]
        elif path == '/community/message/pop_message.html' and member:
            today = datetime.date.today()
            left = (40 if today.day == 1 else 10) - sent[member, today]
            if field('reg') == 'ok' and left > 0:
                print('from %s to %s: %s' % (field('phone'), field('group_name1'), field('to_message')), flush=True)
                sent[member, today] += 1
                left -= 1
            page = '사용가능 문자 : <font color="#FF6600"><strong>%d</strong>' % left
        elif path == '/community/message/pop_message.html':
            page = '<a href="http://www.joyzen.co.kr/planShop/0814/plan_080417_sms.html">'
        self.end_headers()
        self.wfile.write(page.encode('euc-kr'))


HTTPServer(('127.0.0.1', int(sys.argv[1])), Joyzen).serve_forever()
