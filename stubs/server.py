# Stands in for the card server: designer page, SOAP service and card images, kept in memory.
import base64, re, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, unquote
from xml.sax.saxutils import escape

PNG = base64.b64decode('iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=')
cards, friends = {}, []


class Handler(BaseHTTPRequestHandler):
    def answer(self, body, kind='text/html; charset=utf-8', status=200):
        self.send_response(status)
        self.send_header('Content-Type', kind)
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        if self.path.startswith('/Client/'):
            return self.answer(b'<form method=post>Name <input name=REAL_NAME> Account <input name=USER_IDENTITY>'
                               b' Woman <input type=checkbox name=SEX> <input type=submit></form>')
        known = unquote(self.path) in ['/Cartes/%s.png' % c['USER_IDENTITY'] for c in cards.values()]
        self.answer(PNG * known, 'image/png', 200 if known else 404)

    def do_POST(self):
        body = self.rfile.read(int(self.headers['Content-Length'])).decode()
        if self.path.startswith('/Client/'):
            form, id = parse_qs(body), len(cards) + 1
            cards[id] = dict(ID=id, USER_IDENTITY=form['USER_IDENTITY'][0], REAL_NAME=form['REAL_NAME'][0],
                             SEX=str('SEX' in form).lower(), Login_state=-1, Port=0)
            return self.answer(b'<script>window.external.CreateCarte(%d)</script>' % id)
        method = self.headers['SOAPAction'].strip('"').split('/')[-1]
        args = dict((k, int(v)) for k, v in re.findall(r'<(\w+)>(-?\d+)<', body))
        if method == 'AddFriendCard':
            friends.append((args['accountID'], args['carteID']))
            result = str(args['carteID'] in cards).lower()
        else:
            result = ''.join('<%s>%s</%s>' % (k, escape(str(v)), k) for k, v in cards.get(args['id'], {}).items())
        self.answer(('<Envelope xmlns="http://schemas.xmlsoap.org/soap/envelope/"><Body><{0}Response xmlns="http://tempuri.org/">'
                     + '<{0}Result>{1}</{0}Result>' * bool(result) + '</{0}Response></Body></Envelope>').format(method, result).encode(), 'text/xml; charset=utf-8')


HTTPServer(('127.0.0.1', int((sys.argv + ['8731'])[1])), Handler).serve_forever()
